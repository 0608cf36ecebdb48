-- Products of the start window (005 UserDefinedPage): one NET_T_CHART_STYLE row per product and
-- its series in NET_T_CHART_DATA_CONFIG. STYLEXML holds each product's window style (areas and
-- series named as below; what MediaConfigWindow and ChartConfigPage edit); the start window writes
-- it to xml\<chartid>.xml, which ChildWndTemplate reads, before it opens the product.
-- SQLCONTENT names tables by their T_TABLE_INDEX key between degree signs.
DELETE FROM net_t_chart_data_config WHERE chartid IN (201, 202, 203, 204);
DELETE FROM net_t_chart_style WHERE chartid IN (201, 202, 203, 204);
INSERT INTO net_t_chart_style (chartid, stylexml, fieldtype, chartname, mediatype, inner_index, group_index) VALUES (201, '<Chart>
  <Chart.Style>
    <Setter Property=''BackColor'' Value=''255,255,255''/>
  </Chart.Style>
  <Chart.Title Enabled=''False''/>
  <Chart.ChartArea>
    <ChartArea>
      <CahwtArea.Attribute>
        <Setter Property=''Name'' Value=''Area1''/>
        <Setter Property=''BackColor'' Value=''255,255,255''/>
      </CahwtArea.Attribute>
      <ChartArea.Axis>
        <Axis Name=''AxisX'' Enabled=''True''>
          <Axis.Attribute>
            <Setter Property=''LineColor'' Value=''0,0,0''/>
          </Axis.Attribute>
          <Axis.Title Enabled=''False''/>
          <Axis.Grid>
            <Grid Name=''MajorGrid'' Enabled=''True''><Setter Property=''LineColor'' Value=''200,200,200''/><Setter Property=''LineDashStyle'' Value=''Dot''/></Grid>
            <Grid Name=''MinorGrid'' Enabled=''False''/>
          </Axis.Grid>
          <Axis.LabelStyle Enabled=''True''>
            <Setter Property=''Format'' Value=''MM-dd HH:mm''/>
            <Font><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''8''/></Font>
          </Axis.LabelStyle>
          <Axis.TickMark>
            <TickMark Name=''MajorTickMark'' Enabled=''True''/>
            <TickMark Name=''MinorTickMark'' Enabled=''False''/>
          </Axis.TickMark>
        </Axis>
        <Axis Name=''AxisX2'' Enabled=''False''/>
        <Axis Name=''AxisY'' Enabled=''True''>
          <Axis.Attribute>
            <Setter Property=''LineColor'' Value=''0,0,0''/>
          </Axis.Attribute>
          <Axis.Title Enabled=''True''>
            <Setter Property=''Title'' Value=''km/s''/>
            <TitleFont><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''9''/></TitleFont>
          </Axis.Title>
          <Axis.Grid>
            <Grid Name=''MajorGrid'' Enabled=''True''><Setter Property=''LineColor'' Value=''200,200,200''/><Setter Property=''LineDashStyle'' Value=''Dot''/></Grid>
            <Grid Name=''MinorGrid'' Enabled=''False''/>
          </Axis.Grid>
          <Axis.LabelStyle Enabled=''True''>
            <Setter Property=''Format'' Value=''''/>
            <Font><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''8''/></Font>
          </Axis.LabelStyle>
          <Axis.TickMark>
            <TickMark Name=''MajorTickMark'' Enabled=''True''/>
            <TickMark Name=''MinorTickMark'' Enabled=''False''/>
          </Axis.TickMark>
        </Axis>
        <Axis Name=''AxisY2'' Enabled=''False''/>
      </ChartArea.Axis>
      <ChartArea.Area3DStyle Enabled=''False''/>
    </ChartArea>
  </Chart.ChartArea>
  <Chart.Series>
    <Series>
      <Series.Attribute>
        <Setter Property=''Name'' Value=''Speed''/>
        <Setter Property=''ChartArea'' Value=''Area1''/>
        <Setter Property=''ChartType'' Value=''Line''/>
        <Setter Property=''Color'' Value=''255,140,0''/>
        <Setter Property=''BorderWidth'' Value=''1''/>
        <Setter Property=''XValueType'' Value=''DateTime''/>
      </Series.Attribute>
      <Series.Custom/>
      <Series.Marker Enabled=''False''/>
    </Series>
  </Chart.Series>
  <Chart.ToopTip/>
  <Chart.Custom/>
</Chart>', 'Solar wind', 'Solar wind speed', 'chart', 1, 1);
INSERT INTO net_t_chart_style (chartid, stylexml, fieldtype, chartname, mediatype, inner_index, group_index) VALUES (202, '<Chart>
  <Chart.Style>
    <Setter Property=''BackColor'' Value=''255,255,255''/>
  </Chart.Style>
  <Chart.Title Enabled=''False''/>
  <Chart.ChartArea>
    <ChartArea>
      <CahwtArea.Attribute>
        <Setter Property=''Name'' Value=''Area1''/>
        <Setter Property=''BackColor'' Value=''255,255,255''/>
      </CahwtArea.Attribute>
      <ChartArea.Axis>
        <Axis Name=''AxisX'' Enabled=''True''>
          <Axis.Attribute>
            <Setter Property=''LineColor'' Value=''0,0,0''/>
          </Axis.Attribute>
          <Axis.Title Enabled=''False''/>
          <Axis.Grid>
            <Grid Name=''MajorGrid'' Enabled=''True''><Setter Property=''LineColor'' Value=''200,200,200''/><Setter Property=''LineDashStyle'' Value=''Dot''/></Grid>
            <Grid Name=''MinorGrid'' Enabled=''False''/>
          </Axis.Grid>
          <Axis.LabelStyle Enabled=''True''>
            <Setter Property=''Format'' Value=''MM-dd HH:mm''/>
            <Font><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''8''/></Font>
          </Axis.LabelStyle>
          <Axis.TickMark>
            <TickMark Name=''MajorTickMark'' Enabled=''True''/>
            <TickMark Name=''MinorTickMark'' Enabled=''False''/>
          </Axis.TickMark>
        </Axis>
        <Axis Name=''AxisX2'' Enabled=''False''/>
        <Axis Name=''AxisY'' Enabled=''True''>
          <Axis.Attribute>
            <Setter Property=''IsLogarithmic'' Value=''True''/>
            <Setter Property=''LineColor'' Value=''0,0,0''/>
          </Axis.Attribute>
          <Axis.Title Enabled=''True''>
            <Setter Property=''Title'' Value=''pfu''/>
            <TitleFont><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''9''/></TitleFont>
          </Axis.Title>
          <Axis.Grid>
            <Grid Name=''MajorGrid'' Enabled=''True''><Setter Property=''LineColor'' Value=''200,200,200''/><Setter Property=''LineDashStyle'' Value=''Dot''/></Grid>
            <Grid Name=''MinorGrid'' Enabled=''False''/>
          </Axis.Grid>
          <Axis.LabelStyle Enabled=''True''>
            <Setter Property=''Format'' Value=''''/>
            <Font><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''8''/></Font>
          </Axis.LabelStyle>
          <Axis.TickMark>
            <TickMark Name=''MajorTickMark'' Enabled=''True''/>
            <TickMark Name=''MinorTickMark'' Enabled=''False''/>
          </Axis.TickMark>
        </Axis>
        <Axis Name=''AxisY2'' Enabled=''False''/>
      </ChartArea.Axis>
      <ChartArea.Area3DStyle Enabled=''False''/>
    </ChartArea>
  </Chart.ChartArea>
  <Chart.Series>
    <Series>
      <Series.Attribute>
        <Setter Property=''Name'' Value=''P10''/>
        <Setter Property=''ChartArea'' Value=''Area1''/>
        <Setter Property=''ChartType'' Value=''Line''/>
        <Setter Property=''Color'' Value=''255,0,0''/>
        <Setter Property=''BorderWidth'' Value=''1''/>
        <Setter Property=''XValueType'' Value=''DateTime''/>
      </Series.Attribute>
      <Series.Custom/>
      <Series.Marker Enabled=''False''/>
    </Series>
    <Series>
      <Series.Attribute>
        <Setter Property=''Name'' Value=''P100''/>
        <Setter Property=''ChartArea'' Value=''Area1''/>
        <Setter Property=''ChartType'' Value=''Line''/>
        <Setter Property=''Color'' Value=''0,0,255''/>
        <Setter Property=''BorderWidth'' Value=''1''/>
        <Setter Property=''XValueType'' Value=''DateTime''/>
      </Series.Attribute>
      <Series.Custom/>
      <Series.Marker Enabled=''False''/>
    </Series>
  </Chart.Series>
  <Chart.ToopTip/>
  <Chart.Custom/>
</Chart>', 'Particles', 'Proton flux', 'chart', 1, 2);
INSERT INTO net_t_chart_style (chartid, stylexml, fieldtype, chartname, mediatype, inner_index, group_index) VALUES (203, '<Chart>
  <Chart.Style>
    <Setter Property=''BackColor'' Value=''255,255,255''/>
  </Chart.Style>
  <Chart.Title Enabled=''False''/>
  <Chart.ChartArea>
    <ChartArea>
      <CahwtArea.Attribute>
        <Setter Property=''Name'' Value=''Area1''/>
        <Setter Property=''BackColor'' Value=''255,255,255''/>
      </CahwtArea.Attribute>
      <ChartArea.Axis>
        <Axis Name=''AxisX'' Enabled=''True''>
          <Axis.Attribute>
            <Setter Property=''LineColor'' Value=''0,0,0''/>
          </Axis.Attribute>
          <Axis.Title Enabled=''False''/>
          <Axis.Grid>
            <Grid Name=''MajorGrid'' Enabled=''True''><Setter Property=''LineColor'' Value=''200,200,200''/><Setter Property=''LineDashStyle'' Value=''Dot''/></Grid>
            <Grid Name=''MinorGrid'' Enabled=''False''/>
          </Axis.Grid>
          <Axis.LabelStyle Enabled=''True''>
            <Setter Property=''Format'' Value=''MM-dd HH:mm''/>
            <Font><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''8''/></Font>
          </Axis.LabelStyle>
          <Axis.TickMark>
            <TickMark Name=''MajorTickMark'' Enabled=''True''/>
            <TickMark Name=''MinorTickMark'' Enabled=''False''/>
          </Axis.TickMark>
        </Axis>
        <Axis Name=''AxisX2'' Enabled=''False''/>
        <Axis Name=''AxisY'' Enabled=''True''>
          <Axis.Attribute>
            <Setter Property=''LineColor'' Value=''0,0,0''/>
          </Axis.Attribute>
          <Axis.Title Enabled=''True''>
            <Setter Property=''Title'' Value=''Kp''/>
            <TitleFont><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''9''/></TitleFont>
          </Axis.Title>
          <Axis.Grid>
            <Grid Name=''MajorGrid'' Enabled=''True''><Setter Property=''LineColor'' Value=''200,200,200''/><Setter Property=''LineDashStyle'' Value=''Dot''/></Grid>
            <Grid Name=''MinorGrid'' Enabled=''False''/>
          </Axis.Grid>
          <Axis.LabelStyle Enabled=''True''>
            <Setter Property=''Format'' Value=''''/>
            <Font><Setter Property=''Name'' Value=''Arial''/><Setter Property=''Size'' Value=''8''/></Font>
          </Axis.LabelStyle>
          <Axis.TickMark>
            <TickMark Name=''MajorTickMark'' Enabled=''True''/>
            <TickMark Name=''MinorTickMark'' Enabled=''False''/>
          </Axis.TickMark>
        </Axis>
        <Axis Name=''AxisY2'' Enabled=''False''/>
      </ChartArea.Axis>
      <ChartArea.Area3DStyle Enabled=''False''/>
    </ChartArea>
  </Chart.ChartArea>
  <Chart.Series>
    <Series>
      <Series.Attribute>
        <Setter Property=''Name'' Value=''Kp''/>
        <Setter Property=''ChartArea'' Value=''Area1''/>
        <Setter Property=''ChartType'' Value=''Column''/>
        <Setter Property=''Color'' Value=''0,128,0''/>
        <Setter Property=''BorderWidth'' Value=''1''/>
        <Setter Property=''XValueType'' Value=''DateTime''/>
      </Series.Attribute>
      <Series.Custom/>
      <Series.Marker Enabled=''False''/>
    </Series>
  </Chart.Series>
  <Chart.ToopTip/>
  <Chart.Custom/>
</Chart>', 'Geomagnetic', 'Kp index', 'chart', 1, 3);
INSERT INTO net_t_chart_style (chartid, stylexml, fieldtype, chartname, mediatype, inner_index, group_index) VALUES (204, '<Movie>
  <description>SOHO EIT 304</description>
  <borderColor>255,76,76,76</borderColor>
  <bgColor>255,255,255,255</bgColor>
  <menuColor>255,43,74,111</menuColor>
  <menuVisible>true</menuVisible>
  <interval>500</interval>
  <maxZoomValue>4</maxZoomValue>
  <curIndexC>255,255,255,255</curIndexC>
  <curIndexBgC>255,43,74,111</curIndexBgC>
  <imgWidth>400</imgWidth>
  <bindWidthHeight>None</bindWidthHeight>
</Movie>', 'Sun images', 'SOHO EIT 304', 'movie', 1, 4);
INSERT INTO net_t_chart_data_config (seriesid, chartid, seriesname, dbname, sqlcontent, badflag, termdesc, timename, timerange, timeformat, fileserver, timemode, haswhere, areaname, gapflag)
  VALUES (2011, 201, 'Speed', 'sepcdb', 'select tm, speed from °ACE_SWEPAM°', '-9999.9', 'Solar wind speed (km/s)', 'tm', 'day-2', 'yyyyMMddHHmm', NULL, NULL, 'false', 'Area1', NULL);
INSERT INTO net_t_chart_data_config (seriesid, chartid, seriesname, dbname, sqlcontent, badflag, termdesc, timename, timerange, timeformat, fileserver, timemode, haswhere, areaname, gapflag)
  VALUES (2021, 202, 'P10', 'sepcdb', 'select tm, p10 from °GOES_PROTON°', '-9999.9', 'Proton flux >10 MeV (pfu)', 'tm', 'day-2', 'yyyyMMddHHmm', NULL, NULL, 'false', 'Area1', NULL);
INSERT INTO net_t_chart_data_config (seriesid, chartid, seriesname, dbname, sqlcontent, badflag, termdesc, timename, timerange, timeformat, fileserver, timemode, haswhere, areaname, gapflag)
  VALUES (2022, 202, 'P100', 'sepcdb', 'select tm, p100 from °GOES_PROTON°', '-9999.9', 'Proton flux >100 MeV (pfu)', 'tm', 'day-2', 'yyyyMMddHHmm', NULL, NULL, 'false', 'Area1', NULL);
INSERT INTO net_t_chart_data_config (seriesid, chartid, seriesname, dbname, sqlcontent, badflag, termdesc, timename, timerange, timeformat, fileserver, timemode, haswhere, areaname, gapflag)
  VALUES (2031, 203, 'Kp', 'sepcdb', 'select tm, kp from °KP°', '-9999.9', 'Planetary Kp', 'tm', 'day-2', 'yyyyMMddHHmm', NULL, NULL, 'false', 'Area1', NULL);
INSERT INTO net_t_chart_data_config (seriesid, chartid, seriesname, dbname, sqlcontent, badflag, termdesc, timename, timerange, timeformat, fileserver, timemode, haswhere, areaname, gapflag)
  VALUES (2041, 204, 'EIT304', 'sepcdb', 'select day_hhmm, path from °T_SOHO_EIT_304_IMAGE°', NULL, 'SOHO EIT 304 images', 'day_hhmm', 'day-2', 'yyyyMMddHHmm', 'sepcdata', NULL, 'false', 'Area1', NULL);
-- Each product's icon (a 16x16 PNG), as the windows' save stores one and their Edit reads it.
UPDATE net_t_chart_style SET iconsource = x'89504E470D0A1A0A0000000D4948445200000010000000100103000000253D6D2200000006504C54452B4A6FFFFFFFB9B4CD95000000124944415478DA63F8FF9FA1819158F4FF3F000CA80B0B0D162F470000000049454E44AE426082' WHERE chartid IN (201, 202, 203, 204);
