-- ZJY_CHART rows read by 007 VelteTix (SpeedPlot, SetSerie): the data configuration the field
-- and image trees come from (index names of t_table_index, their fields), the default area
-- styles (非对数坐标/对数坐标) and series styles (曲线/柱子/散点), and one saved series style
-- (coloured Kp bars) a field names by SerieAppId. Loaded after 10_schema.sql.

INSERT INTO zjy_chart (id, type, flag, name, content) VALUES (7001, '数据配置', NULL, NULL, '<DataConfig Note="数据配置">
  <Table Name="ACE_SWEPAM" Type="chart" Note="ACE太阳风">
    <Field Name="tm" Note="时间" Axis="X" Format="yyyyMMddHHmm" MissingFlag=""/>
    <Field Name="speed" Note="太阳风速度" Axis="Y" BadData="-9999.9" Log="false" SingleArea="1" Type="曲线" Color="0,110,152" identification="Vsw" unit="km/s"/>
    <Field Name="density" Note="质子密度" Axis="Y" BadData="-9999.9" Log="false" SingleArea="2" Type="曲线" Color="200,80,0" identification="Np" unit="p/cc"/>
    <Field Name="temperature" Note="离子温度" Axis="Y" BadData="-9999.9,-100000" Log="true" SingleArea="3" Type="曲线" Color="120,0,160" identification="T" unit="K"/>
  </Table>
  <Table Name="GOES_PROTON" Type="chart" Note="GOES质子通量">
    <Field Name="tm" Note="时间" Axis="X" Format="yyyyMMddHHmm" MissingFlag=""/>
    <Field Name="p10" Note="质子通量>10MeV" Axis="Y" BadData="-100000" Log="true" SingleArea="1" Type="曲线" Color="220,0,0" identification=">10MeV" unit="pfu"/>
    <Field Name="p50" Note="质子通量>50MeV" Axis="Y" BadData="-100000" Log="true" SingleArea="1" Type="曲线" Color="0,150,0" identification=">50MeV" unit="pfu"/>
    <Field Name="p100" Note="质子通量>100MeV" Axis="Y" BadData="-100000" Log="true" SingleArea="1" Type="曲线" Color="0,0,220" identification=">100MeV" unit="pfu"/>
  </Table>
  <Table Name="KP" Type="chart" Note="Kp指数">
    <Field Name="tm" Note="时间" Axis="X" Format="yyyyMMddHHmm" MissingFlag=""/>
    <Field Name="kp" Note="Kp指数" Axis="Y" BadData="-1" Log="false" SingleArea="1" Type="柱子" MinValue="0" MaxValue="9" Interval="1" SerieAppId="7010" identification="Kp"/>
  </Table>
  <Table Name="T_SOHO_EIT_304_IMAGE" Type="image" Note="SOHO EIT 304">
    <Field Name="day_hhmm" Type="Time" Format="yyyyMMddHHmm"/>
    <Field Name="path" Type="Path" FileServer="sepcdata"/>
  </Table>
  <Table Name="T_SOHO_LASCO_C3_IMAGE" Type="image" Note="SOHO LASCO C3">
    <Field Name="day_hhmm" Type="Time" Format="yyyyMMddHHmm"/>
    <Field Name="path" Type="Path" FileServer="sepcdata"/>
  </Table>
  <Table Name="T_SDO_HMI_MAG_IMAGE" Type="image" Note="SDO HMI 磁图">
    <Field Name="day_hhmmss" Type="Time" Format="yyyyMMddHHmmss"/>
    <Field Name="path" Type="Path" FileServer="sepcdata"/>
  </Table>
</DataConfig>');
INSERT INTO zjy_chart (id, type, flag, name, content) VALUES (7002, '默认样式', 'ChartArea', '非对数坐标', '<ChartArea Note="区域1" ItemName="Item1" Menu="Delete">
  <CahwtArea.Attribute Note="属性">
    <Setter Property="Name" Value="Area1" Note="名称"/>
    <Setter Property="AlignWithChartArea" Value="Area1" Note="该区域要对齐的区域名称"/>
    <Setter Property="BorderDashStyle" Value="Solid" Note="图标边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]"/>
    <Setter Property="BorderWidth" Value="1" Note="边框宽度"/>
    <Setter Property="BorderColor" Value="160,160,160" Note="边框颜色"/>
    <Setter Property="BackColor" Value="255,255,255" Note="背景颜色"/>
  </CahwtArea.Attribute>
  <ChartArea.Position Note="位置">
    <Setter Property="X" Value="3" Note="原点X(%)"/>
    <Setter Property="Y" Value="0" Note="原点Y(%)"/>
    <Setter Property="Width" Value="95" Note="宽度(%)"/>
    <Setter Property="Height" Value="98.5" Note="高度(%)"/>
  </ChartArea.Position>
  <ChartArea.Axis Note="坐标轴">
    <Axis Name="AxisX" Enabled="True" Note="AxisX" ItemName="Item1">
      <Axis.Attribute Note="坐标轴属性">
        <Setter Property="LineColor" Value="100,100,100" Note="线颜色"/>
        <Setter Property="LineWidth" Value="1" Note="线宽"/>
        <Setter Property="IsLogarithmic" Value="False" Note="是否对数坐标"/>
        <Setter Property="Minimum" Value="" Note="最小值"/>
        <Setter Property="Maximum" Value="" Note="最大值"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
      </Axis.Attribute>
      <Axis.Title Enabled="False" Note="坐标轴文字">
        <Setter Property="Title" Value="时间" Note="坐标轴文字内容"/>
        <TitleFont Note="标题文字样式">
          <Setter Property="Name" Value="黑体" Note="字体"/>
          <Setter Property="Size" Value="9" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </TitleFont>
      </Axis.Title>
      <Axis.Grid Note="网格线">
        <Grid Name="MajorGrid" Enabled="True" Note="主要网格线">
          <Setter Property="LineDashStyle" Value="Dot" Note="网格线样式[NotSet:不设置线型;Dash:虚线;Dot:点线;Solid:实线]"/>
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
          <Setter Property="LineColor" Value="200,200,200" Note="线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </Grid>
        <Grid Name="MinorGrid" Enabled="False" Note="次要网格线">
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
        </Grid>
      </Axis.Grid>
      <Axis.LabelStyle Enabled="True" Note="标签">
        <Setter Property="ForeColor" Value="0,0,0" Note="字体颜色"/>
        <Setter Property="Format" Value="MM-dd HH:mm" Note="文字格式"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
        <Font Note="字体">
          <Setter Property="Name" Value="Arial" Note="字体"/>
          <Setter Property="Size" Value="8" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </Font>
      </Axis.LabelStyle>
      <Axis.TickMark Note="刻度线属性">
        <TickMark Name="MajorTickMark" Enabled="True" Note="主要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
          <Setter Property="LineColor" Value="100,100,100" Note="刻度线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </TickMark>
        <TickMark Name="MinorTickMark" Enabled="False" Note="次要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
        </TickMark>
      </Axis.TickMark>
    </Axis>
    <Axis Name="AxisY" Enabled="True" Note="AxisY" ItemName="Item2">
      <Axis.Attribute Note="坐标轴属性">
        <Setter Property="LineColor" Value="100,100,100" Note="线颜色"/>
        <Setter Property="LineWidth" Value="1" Note="线宽"/>
        <Setter Property="IsLogarithmic" Value="False" Note="是否对数坐标"/>
        <Setter Property="LogarithmBase" Value="10" Note="对数基数"/>
        <Setter Property="Minimum" Value="" Note="最小值"/>
        <Setter Property="Maximum" Value="" Note="最大值"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
      </Axis.Attribute>
      <Axis.Title Enabled="False" Note="坐标轴文字">
        <Setter Property="Title" Value="" Note="坐标轴文字内容"/>
        <TitleFont Note="标题文字样式">
          <Setter Property="Name" Value="黑体" Note="字体"/>
          <Setter Property="Size" Value="9" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </TitleFont>
      </Axis.Title>
      <Axis.Grid Note="网格线">
        <Grid Name="MajorGrid" Enabled="True" Note="主要网格线">
          <Setter Property="LineDashStyle" Value="Dot" Note="网格线样式[NotSet:不设置线型;Dash:虚线;Dot:点线;Solid:实线]"/>
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
          <Setter Property="LineColor" Value="200,200,200" Note="线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </Grid>
        <Grid Name="MinorGrid" Enabled="False" Note="次要网格线">
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
        </Grid>
      </Axis.Grid>
      <Axis.LabelStyle Enabled="True" Note="标签">
        <Setter Property="ForeColor" Value="0,0,0" Note="字体颜色"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
        <Font Note="字体">
          <Setter Property="Name" Value="Arial" Note="字体"/>
          <Setter Property="Size" Value="8" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </Font>
      </Axis.LabelStyle>
      <Axis.TickMark Note="刻度线属性">
        <TickMark Name="MajorTickMark" Enabled="True" Note="主要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
          <Setter Property="LineColor" Value="100,100,100" Note="刻度线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </TickMark>
        <TickMark Name="MinorTickMark" Enabled="False" Note="次要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
        </TickMark>
      </Axis.TickMark>
    </Axis>
  </ChartArea.Axis>
  <ChartArea.Area3DStyle Enabled="False" Note="三维样式"/>
</ChartArea>');
INSERT INTO zjy_chart (id, type, flag, name, content) VALUES (7003, '默认样式', 'ChartArea', '对数坐标', '<ChartArea Note="区域1" ItemName="Item1" Menu="Delete">
  <CahwtArea.Attribute Note="属性">
    <Setter Property="Name" Value="Area1" Note="名称"/>
    <Setter Property="AlignWithChartArea" Value="Area1" Note="该区域要对齐的区域名称"/>
    <Setter Property="BorderDashStyle" Value="Solid" Note="图标边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]"/>
    <Setter Property="BorderWidth" Value="1" Note="边框宽度"/>
    <Setter Property="BorderColor" Value="160,160,160" Note="边框颜色"/>
    <Setter Property="BackColor" Value="255,255,255" Note="背景颜色"/>
  </CahwtArea.Attribute>
  <ChartArea.Position Note="位置">
    <Setter Property="X" Value="3" Note="原点X(%)"/>
    <Setter Property="Y" Value="0" Note="原点Y(%)"/>
    <Setter Property="Width" Value="95" Note="宽度(%)"/>
    <Setter Property="Height" Value="98.5" Note="高度(%)"/>
  </ChartArea.Position>
  <ChartArea.Axis Note="坐标轴">
    <Axis Name="AxisX" Enabled="True" Note="AxisX" ItemName="Item1">
      <Axis.Attribute Note="坐标轴属性">
        <Setter Property="LineColor" Value="100,100,100" Note="线颜色"/>
        <Setter Property="LineWidth" Value="1" Note="线宽"/>
        <Setter Property="IsLogarithmic" Value="False" Note="是否对数坐标"/>
        <Setter Property="Minimum" Value="" Note="最小值"/>
        <Setter Property="Maximum" Value="" Note="最大值"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
      </Axis.Attribute>
      <Axis.Title Enabled="False" Note="坐标轴文字">
        <Setter Property="Title" Value="时间" Note="坐标轴文字内容"/>
        <TitleFont Note="标题文字样式">
          <Setter Property="Name" Value="黑体" Note="字体"/>
          <Setter Property="Size" Value="9" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </TitleFont>
      </Axis.Title>
      <Axis.Grid Note="网格线">
        <Grid Name="MajorGrid" Enabled="True" Note="主要网格线">
          <Setter Property="LineDashStyle" Value="Dot" Note="网格线样式[NotSet:不设置线型;Dash:虚线;Dot:点线;Solid:实线]"/>
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
          <Setter Property="LineColor" Value="200,200,200" Note="线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </Grid>
        <Grid Name="MinorGrid" Enabled="False" Note="次要网格线">
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
        </Grid>
      </Axis.Grid>
      <Axis.LabelStyle Enabled="True" Note="标签">
        <Setter Property="ForeColor" Value="0,0,0" Note="字体颜色"/>
        <Setter Property="Format" Value="MM-dd HH:mm" Note="文字格式"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
        <Font Note="字体">
          <Setter Property="Name" Value="Arial" Note="字体"/>
          <Setter Property="Size" Value="8" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </Font>
      </Axis.LabelStyle>
      <Axis.TickMark Note="刻度线属性">
        <TickMark Name="MajorTickMark" Enabled="True" Note="主要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
          <Setter Property="LineColor" Value="100,100,100" Note="刻度线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </TickMark>
        <TickMark Name="MinorTickMark" Enabled="False" Note="次要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
        </TickMark>
      </Axis.TickMark>
    </Axis>
    <Axis Name="AxisY" Enabled="True" Note="AxisY" ItemName="Item2">
      <Axis.Attribute Note="坐标轴属性">
        <Setter Property="LineColor" Value="100,100,100" Note="线颜色"/>
        <Setter Property="LineWidth" Value="1" Note="线宽"/>
        <Setter Property="IsLogarithmic" Value="True" Note="是否对数坐标"/>
        <Setter Property="LogarithmBase" Value="10" Note="对数基数"/>
        <Setter Property="Minimum" Value="" Note="最小值"/>
        <Setter Property="Maximum" Value="" Note="最大值"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
      </Axis.Attribute>
      <Axis.Title Enabled="False" Note="坐标轴文字">
        <Setter Property="Title" Value="" Note="坐标轴文字内容"/>
        <TitleFont Note="标题文字样式">
          <Setter Property="Name" Value="黑体" Note="字体"/>
          <Setter Property="Size" Value="9" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </TitleFont>
      </Axis.Title>
      <Axis.Grid Note="网格线">
        <Grid Name="MajorGrid" Enabled="True" Note="主要网格线">
          <Setter Property="LineDashStyle" Value="Dot" Note="网格线样式[NotSet:不设置线型;Dash:虚线;Dot:点线;Solid:实线]"/>
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
          <Setter Property="LineColor" Value="200,200,200" Note="线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </Grid>
        <Grid Name="MinorGrid" Enabled="False" Note="次要网格线">
          <Setter Property="LineWidth" Value="1" Note="线宽度"/>
        </Grid>
      </Axis.Grid>
      <Axis.LabelStyle Enabled="True" Note="标签">
        <Setter Property="ForeColor" Value="0,0,0" Note="字体颜色"/>
        <Setter Property="Interval" Value="" Note="间隔值"/>
        <Font Note="字体">
          <Setter Property="Name" Value="Arial" Note="字体"/>
          <Setter Property="Size" Value="8" Note="字体大小"/>
          <Setter Property="Blod" Value="False" Note="是否采用粗体"/>
        </Font>
      </Axis.LabelStyle>
      <Axis.TickMark Note="刻度线属性">
        <TickMark Name="MajorTickMark" Enabled="True" Note="主要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
          <Setter Property="LineColor" Value="100,100,100" Note="刻度线颜色"/>
          <Setter Property="Interval" Value="" Note="间隔值"/>
        </TickMark>
        <TickMark Name="MinorTickMark" Enabled="False" Note="次要刻度线属性">
          <Setter Property="Size" Value="1" Note="相对长度"/>
        </TickMark>
      </Axis.TickMark>
    </Axis>
  </ChartArea.Axis>
  <ChartArea.Area3DStyle Enabled="False" Note="三维样式"/>
</ChartArea>');
INSERT INTO zjy_chart (id, type, flag, name, content) VALUES (7004, '默认样式', 'Series', '曲线', '<Series Note="序列1" ItemName="Item1" Menu="Delete">
  <Series.Attribute Note="属性">
    <Setter Property="Name" Value="Series1" Note="名称"/>
    <Setter Property="ChartArea" Value="Area1" Note="所在区域名称"/>
    <Setter Property="Legend" Value="Default" Note="所在图例名称"/>
    <Setter Property="ChartType" Value="Line" Note="序列类型[Line:折线图;Spline:平滑线;StepLine:阶梯线;FastLine:快速扫描线;Column:柱子;Area:面积图;Point:散点;RangeColumn:范围柱]"/>
    <Setter Property="BorderWidth" Value="1" Note="数据点边框宽度"/>
    <Setter Property="BorderColor" Value="0,110,152" Note="数据点边框颜色"/>
    <Setter Property="Color" Value="0,110,152" Note="数据点颜色"/>
    <Setter Property="IsValueShownAsLabel" Value="False" Note="是否使用标签显示数据点值"/>
    <Setter Property="XValueType" Value="DateTime" Note="x轴数据类型[Double;Single;Int32;String;DateTime]"/>
    <Setter Property="YValueType" Value="Double" Note="y轴数据类型[Double;Single;Int32;String;DateTime]"/>
  </Series.Attribute>
  <Series.Custom Note="自定义">
    <Setter Property="PointWidth" Value="0.8" Note="柱子和范围柱宽度占柱子可分配宽度的百分比"/>
  </Series.Custom>
  <Series.Marker Enabled="False" Note="标记">
    <Setter Property="MarkerStyle" Value="Circle" Note="标记样式[Square:正方形标记;Circle:圆形标记;Diamond:菱形标记;Triangle:三角形标记;Cross:十字形标记]"/>
    <Setter Property="MarkerSize" Value="4" Note="标记大小"/>
    <Setter Property="MarkerColor" Value="0,110,152" Note="标记填充颜色"/>
    <Setter Property="MarkerBorderColor" Value="0,110,152" Note="标记边框颜色"/>
    <Setter Property="MarkerBorderWidth" Value="1" Note="标记边框宽度"/>
  </Series.Marker>
</Series>');
INSERT INTO zjy_chart (id, type, flag, name, content) VALUES (7005, '默认样式', 'Series', '柱子', '<Series Note="序列1" ItemName="Item1" Menu="Delete">
  <Series.Attribute Note="属性">
    <Setter Property="Name" Value="Series1" Note="名称"/>
    <Setter Property="ChartArea" Value="Area1" Note="所在区域名称"/>
    <Setter Property="Legend" Value="Default" Note="所在图例名称"/>
    <Setter Property="ChartType" Value="Column" Note="序列类型[Line:折线图;Spline:平滑线;StepLine:阶梯线;FastLine:快速扫描线;Column:柱子;Area:面积图;Point:散点;RangeColumn:范围柱]"/>
    <Setter Property="BorderWidth" Value="1" Note="数据点边框宽度"/>
    <Setter Property="BorderColor" Value="0,110,152" Note="数据点边框颜色"/>
    <Setter Property="Color" Value="0,110,152" Note="数据点颜色"/>
    <Setter Property="IsValueShownAsLabel" Value="False" Note="是否使用标签显示数据点值"/>
    <Setter Property="XValueType" Value="DateTime" Note="x轴数据类型[Double;Single;Int32;String;DateTime]"/>
    <Setter Property="YValueType" Value="Double" Note="y轴数据类型[Double;Single;Int32;String;DateTime]"/>
  </Series.Attribute>
  <Series.Custom Note="自定义">
    <Setter Property="PointWidth" Value="0.8" Note="柱子和范围柱宽度占柱子可分配宽度的百分比"/>
  </Series.Custom>
  <Series.Marker Enabled="False" Note="标记">
    <Setter Property="MarkerStyle" Value="Circle" Note="标记样式[Square:正方形标记;Circle:圆形标记;Diamond:菱形标记;Triangle:三角形标记;Cross:十字形标记]"/>
    <Setter Property="MarkerSize" Value="4" Note="标记大小"/>
    <Setter Property="MarkerColor" Value="0,110,152" Note="标记填充颜色"/>
    <Setter Property="MarkerBorderColor" Value="0,110,152" Note="标记边框颜色"/>
    <Setter Property="MarkerBorderWidth" Value="1" Note="标记边框宽度"/>
  </Series.Marker>
</Series>');
INSERT INTO zjy_chart (id, type, flag, name, content) VALUES (7006, '默认样式', 'Series', '散点', '<Series Note="序列1" ItemName="Item1" Menu="Delete">
  <Series.Attribute Note="属性">
    <Setter Property="Name" Value="Series1" Note="名称"/>
    <Setter Property="ChartArea" Value="Area1" Note="所在区域名称"/>
    <Setter Property="Legend" Value="Default" Note="所在图例名称"/>
    <Setter Property="ChartType" Value="Point" Note="序列类型[Line:折线图;Spline:平滑线;StepLine:阶梯线;FastLine:快速扫描线;Column:柱子;Area:面积图;Point:散点;RangeColumn:范围柱]"/>
    <Setter Property="BorderWidth" Value="1" Note="数据点边框宽度"/>
    <Setter Property="BorderColor" Value="0,110,152" Note="数据点边框颜色"/>
    <Setter Property="Color" Value="0,110,152" Note="数据点颜色"/>
    <Setter Property="IsValueShownAsLabel" Value="False" Note="是否使用标签显示数据点值"/>
    <Setter Property="XValueType" Value="DateTime" Note="x轴数据类型[Double;Single;Int32;String;DateTime]"/>
    <Setter Property="YValueType" Value="Double" Note="y轴数据类型[Double;Single;Int32;String;DateTime]"/>
  </Series.Attribute>
  <Series.Custom Note="自定义">
    <Setter Property="PointWidth" Value="0.8" Note="柱子和范围柱宽度占柱子可分配宽度的百分比"/>
  </Series.Custom>
  <Series.Marker Enabled="True" Note="标记">
    <Setter Property="MarkerStyle" Value="Circle" Note="标记样式[Square:正方形标记;Circle:圆形标记;Diamond:菱形标记;Triangle:三角形标记;Cross:十字形标记]"/>
    <Setter Property="MarkerSize" Value="4" Note="标记大小"/>
    <Setter Property="MarkerColor" Value="0,110,152" Note="标记填充颜色"/>
    <Setter Property="MarkerBorderColor" Value="0,110,152" Note="标记边框颜色"/>
    <Setter Property="MarkerBorderWidth" Value="1" Note="标记边框宽度"/>
  </Series.Marker>
</Series>');
INSERT INTO zjy_chart (id, type, flag, name, content) VALUES (7010, '序列配置', 'series', NULL, '<AppSerie Note="定制序列">
  <Series Note="序列1" ItemName="Item1" Menu="Delete">
    <Series.Attribute Note="属性">
      <Setter Property="Name" Value="Series1" Note="名称"/>
      <Setter Property="ChartArea" Value="Area1" Note="所在区域名称"/>
      <Setter Property="Legend" Value="Default" Note="所在图例名称"/>
      <Setter Property="ChartType" Value="Column" Note="序列类型[Line:折线图;Spline:平滑线;StepLine:阶梯线;FastLine:快速扫描线;Column:柱子;Area:面积图;Point:散点;RangeColumn:范围柱]"/>
      <Setter Property="BorderWidth" Value="1" Note="数据点边框宽度"/>
      <Setter Property="BorderColor" Value="0,110,152" Note="数据点边框颜色"/>
      <Setter Property="Color" Value="0,110,152" Note="数据点颜色"/>
      <Setter Property="IsValueShownAsLabel" Value="False" Note="是否使用标签显示数据点值"/>
      <Setter Property="XValueType" Value="DateTime" Note="x轴数据类型[Double;Single;Int32;String;DateTime]"/>
      <Setter Property="YValueType" Value="Double" Note="y轴数据类型[Double;Single;Int32;String;DateTime]"/>
    </Series.Attribute>
    <Series.Custom Note="自定义">
      <Setter Property="PointWidth" Value="0.8" Note="柱子和范围柱宽度占柱子可分配宽度的百分比"/>
    </Series.Custom>
    <Series.Marker Enabled="False" Note="标记">
      <Setter Property="MarkerStyle" Value="Circle" Note="标记样式[Square:正方形标记;Circle:圆形标记;Diamond:菱形标记;Triangle:三角形标记;Cross:十字形标记]"/>
      <Setter Property="MarkerSize" Value="4" Note="标记大小"/>
      <Setter Property="MarkerColor" Value="0,110,152" Note="标记填充颜色"/>
      <Setter Property="MarkerBorderColor" Value="0,110,152" Note="标记边框颜色"/>
      <Setter Property="MarkerBorderWidth" Value="1" Note="标记边框宽度"/>
    </Series.Marker>
  </Series>
  <Color Note="彩色序列" ItemName="Item1" Menu="Delete">
    <Setter Property="seriesName" Value="Series1" Note="序列名称"/>
    <Datas Note="起始颜色数据" Menu="Add" AddType="SeriesData">
      <Data Note="数据" ItemName="Item1" Menu="Delete">
        <Setter Property="Start" Value="0" Note="起始值"/>
        <Setter Property="End" Value="4" Note="结束值"/>
        <Setter Property="Color" Value="0,160,0" Note="颜色"/>
      </Data>
      <Data Note="数据" ItemName="Item2" Menu="Delete">
        <Setter Property="Start" Value="4" Note="起始值"/>
        <Setter Property="End" Value="5" Note="结束值"/>
        <Setter Property="Color" Value="230,180,0" Note="颜色"/>
      </Data>
      <Data Note="数据" ItemName="Item3" Menu="Delete">
        <Setter Property="Start" Value="5" Note="起始值"/>
        <Setter Property="End" Value="9" Note="结束值"/>
        <Setter Property="Color" Value="220,0,0" Note="颜色"/>
      </Data>
    </Datas>
  </Color>
</AppSerie>');
COMMIT;
